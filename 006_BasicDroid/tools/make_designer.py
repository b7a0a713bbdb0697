#!/usr/bin/env python3
"""Regenerates a Resource.designer.cs (the R class) from the resource files with aapt.

Not part of the build. Needs Debian's `aapt` and `android-framework-res`.
Usage: make_designer.py RESOURCES_DIR[:LIBRARY_RESOURCES_DIR...] MANIFEST DESIGNER NAMESPACE [--library]
(--library: a library's R, whose fields are static, not const, so the app gives them its numbers at run time)
(an app's R holds its libraries' names too; the app's files win, as in Android's merge)

Values already in DESIGNER keep theirs (a public.xml fixes them for aapt); new names get the
next free entry of their type, new types the next free type id (0x7fTTEEEE, aapt's scheme).
Layout/drawable/anim file names are lowercased for aapt, as Xamarin.Android does.
"""
import os, re, shutil, subprocess, sys, tempfile

FRAMEWORK = '/usr/share/android-framework-res/framework-res.apk'
CLASS = {'anim': 'Animation', 'array': 'Array', 'attr': 'Attribute', 'bool': 'Boolean', 'color': 'Color',
         'dimen': 'Dimension', 'drawable': 'Drawable', 'id': 'Id', 'integer': 'Integer', 'interpolator': 'Interpolator',
         'layout': 'Layout', 'mipmap': 'Mipmap', 'string': 'String', 'style': 'Style', 'xml': 'Xml', 'raw': 'Raw'}
res_dir, manifest, designer, namespace = sys.argv[1:5]
field = 'static' if '--library' in sys.argv[5:] else 'const'


def aapt(dirs, out):
    os.makedirs(out, exist_ok=True)
    cmd = ['aapt', 'package', '-f', '-m', '--auto-add-overlay', '-J', out, '-M', manifest, '-I', FRAMEWORK]
    subprocess.run(cmd + [a for d in dirs for a in ('-S', d)], check=True)
    java = open(next(os.path.join(d, f) for d, _, fs in os.walk(out) for f in fs if f == 'R.java')).read()
    r = {}
    for t, body in re.findall(r'public static final class (\w+) \{(.*?)\n    \}', java, re.S):
        r[t] = dict((n, int(v, 16)) for n, v in re.findall(r'public static final int (\w+)=(0x[0-9a-f]+);', body))
    return r


old, head = {}, ''
if os.path.exists(designer):
    text = open(designer, encoding='utf-8-sig').read()
    head = text[:text.index('    public partial class Resource')]
    for cls, body in re.findall(r'\n        public (?:partial )?class (\w+)\s*\{(.*?)\n        \}', text, re.S):
        old[cls] = dict((n, int(v)) for n, v in re.findall(r'public (?:const|static) int (\w+) = (\d+);', body))
if not head:
    head = 'using System.CodeDom.Compiler;\n\nnamespace %s\n{\n' % namespace

tmp = tempfile.mkdtemp()
dirs, names = [], {}
for i, src in enumerate(res_dir.split(os.pathsep)):
    dirs.append(os.path.join(tmp, 'res%d' % i))
    for d, _, fs in os.walk(src):
        sub = os.path.relpath(d, src)
        for f in fs if sub != '.' else []:
            low = f if sub.startswith('values') else f.lower()
            names[os.path.splitext(low)[0]] = os.path.splitext(f)[0]
            os.makedirs(os.path.join(dirs[-1], sub), exist_ok=True)
            shutil.copy(os.path.join(d, f), os.path.join(dirs[-1], sub, low))
res = dirs[0]
first = aapt(dirs, os.path.join(tmp, 'r1'))

used_types = {v >> 16 & 0xff for c in old.values() for v in c.values()}
final, aname = {}, {}
for t in sorted(first, key=lambda t: min(first[t].values(), default=0)):
    cls = CLASS[t]
    ids = dict(old.get(cls, {}))
    if ids:
        tid = next(iter(ids.values())) >> 16 & 0xff
    else:
        tid = next(i for i in range(1, 256) if i not in used_types)
    used_types.add(tid)
    nxt = max((v & 0xffff for v in ids.values()), default=-1) + 1
    for n in sorted(first[t], key=lambda n: first[t][n]):
        name = names.get(n, n) if t in ('layout', 'drawable', 'anim', 'mipmap', 'xml', 'raw') else n
        aname[t, name] = n
        if name not in ids:
            ids[name] = 0x7f000000 | tid << 16 | nxt
            nxt += 1
    final[t] = ids

# aapt again with every id fixed: it checks that the ids are consistent
vals = [os.path.join(d, 'values', f) for d in dirs if os.path.isdir(os.path.join(d, 'values')) for f in os.listdir(os.path.join(d, 'values'))]
declared = set(re.findall(r'<item type="id" name="(\w+)"', ''.join(open(f).read() for f in vals)))
with open(os.path.join(res, 'values', 'public.xml'), 'w') as f:
    f.write('<resources>\n')
    for t, ids in final.items():
        for name, v in ids.items():
            n = aname.get((t, name))
            if n:
                if t == 'id' and n not in declared:  # aapt 1 wants @+id names declared in values to make them public
                    f.write('  <item type="id" name="%s" />\n' % n)
                f.write('  <public type="%s" name="%s" id="0x%08x" />\n' % (t, n, v))
    f.write('</resources>\n')
second = aapt(dirs, os.path.join(tmp, 'r2'))
for t in second:
    for n, v in second[t].items():
        assert v in final[t].values() and aname[t, next(k for k, x in final[t].items() if x == v)] == n, (t, n, hex(v))
shutil.rmtree(tmp)

classes = {CLASS[t]: ids for t, ids in final.items()}
for cls, ids in old.items():
    classes.setdefault(cls, ids)
out = [head.rstrip('\n') + '\n', '    public partial class Resource\n    {\n']
for i, cls in enumerate(sorted(classes)):
    if i:
        out.append('\n')
    out.append('        public %sclass %s\n        {\n' % ('partial ' if cls == 'Id' else '', cls))
    for name in sorted(classes[cls], key=lambda n: (n.lower(), n)):
        v = classes[cls][name]
        out.append('            // aapt resource value: 0x%x\n            public %s int %s = %d;\n\n' % (v, field, name, v))
    out.append('            static %s()\n            {\n                Android.Runtime.ResourceIdManager.UpdateIdValues();\n            }\n\n'
               '            private %s()\n            {\n            }\n        }\n' % (cls, cls))
out.append('    }\n}\n')
open(designer, 'w').write(''.join(out))
